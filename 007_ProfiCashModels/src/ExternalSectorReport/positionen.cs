using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.ExternalSectorReport
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-derivat-zahlung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2")]
    public partial class positionderivatzahlung {

        private richtung zAHLUNGSRICHTUNGField;

        private string kENNZAHLField;

        private string bEZEICHNUNGField;

        private string lANDField;

        private betragtsdeuro bETRAGField;

        public richtung ZAHLUNGSRICHTUNG {
            get {
                return this.zAHLUNGSRICHTUNGField;
            }
            set {
                this.zAHLUNGSRICHTUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string KENNZAHL {
            get {
                return this.kENNZAHLField;
            }
            set {
                this.kENNZAHLField = value;
            }
        }

        public string BEZEICHNUNG {
            get {
                return this.bEZEICHNUNGField;
            }
            set {
                this.bEZEICHNUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string LAND {
            get {
                return this.lANDField;
            }
            set {
                this.lANDField = value;
            }
        }

        public betragtsdeuro BETRAG {
            get {
                return this.bETRAGField;
            }
            set {
                this.bETRAGField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-dikap", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class positiondikap {

        private positiondikapzahlung sTORNODERZAHLUNGField;

        private positiondikapzahlung zAHLUNGField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("STORNO-DER-ZAHLUNG")]
        public positiondikapzahlung STORNODERZAHLUNG {
            get {
                return this.sTORNODERZAHLUNGField;
            }
            set {
                this.sTORNODERZAHLUNGField = value;
            }
        }

        public positiondikapzahlung ZAHLUNG {
            get {
                return this.zAHLUNGField;
            }
            set {
                this.zAHLUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id {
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-dikap-zahlung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class positiondikapzahlung {

        private richtung zAHLUNGSRICHTUNGField;

        private string kENNZAHLField;

        private string zAHLUNGSZWECKField;

        private string lANDField;

        private betragtsdeuro bETRAGField;

        private ve vERRECHNUNGField;

        private bool vERRECHNUNGFieldSpecified;

        public positiondikapzahlung() {
            this.vERRECHNUNGField = ve.Item;
        }

        public richtung ZAHLUNGSRICHTUNG {
            get {
                return this.zAHLUNGSRICHTUNGField;
            }
            set {
                this.zAHLUNGSRICHTUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string KENNZAHL {
            get {
                return this.kENNZAHLField;
            }
            set {
                this.kENNZAHLField = value;
            }
        }

        public string ZAHLUNGSZWECK {
            get {
                return this.zAHLUNGSZWECKField;
            }
            set {
                this.zAHLUNGSZWECKField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string LAND {
            get {
                return this.lANDField;
            }
            set {
                this.lANDField = value;
            }
        }

        public betragtsdeuro BETRAG {
            get {
                return this.bETRAGField;
            }
            set {
                this.bETRAGField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(ve.Item)]
        public ve VERRECHNUNG {
            get {
                return this.vERRECHNUNGField;
            }
            set {
                this.vERRECHNUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VERRECHNUNGSpecified {
            get {
                return this.vERRECHNUNGFieldSpecified;
            }
            set {
                this.vERRECHNUNGFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-dirinv", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class positiondirinv {

        private positiondirinvzahlung sTORNODERZAHLUNGField;

        private positiondirinvzahlung zAHLUNGField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("STORNO-DER-ZAHLUNG")]
        public positiondirinvzahlung STORNODERZAHLUNG {
            get {
                return this.sTORNODERZAHLUNGField;
            }
            set {
                this.sTORNODERZAHLUNGField = value;
            }
        }

        public positiondirinvzahlung ZAHLUNG {
            get {
                return this.zAHLUNGField;
            }
            set {
                this.zAHLUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id {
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-dirinv-zahlung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class positiondirinvzahlung {

        private richtung zAHLUNGSRICHTUNGField;

        private string kENNZAHLField;

        private string iSINField;

        private string wERTPAPIERBEZEICHNUNGField;

        private decimal sTUECKZAHLField;

        private string lANDField;

        private betragtsdeuro bETRAGField;

        private ve vERRECHNUNGField;

        private bool vERRECHNUNGFieldSpecified;

        public positiondirinvzahlung() {
            this.vERRECHNUNGField = ve.Item;
        }

        public richtung ZAHLUNGSRICHTUNG {
            get {
                return this.zAHLUNGSRICHTUNGField;
            }
            set {
                this.zAHLUNGSRICHTUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string KENNZAHL {
            get {
                return this.kENNZAHLField;
            }
            set {
                this.kENNZAHLField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string ISIN {
            get {
                return this.iSINField;
            }
            set {
                this.iSINField = value;
            }
        }

        public string WERTPAPIERBEZEICHNUNG {
            get {
                return this.wERTPAPIERBEZEICHNUNGField;
            }
            set {
                this.wERTPAPIERBEZEICHNUNGField = value;
            }
        }

        public decimal STUECKZAHL {
            get {
                return this.sTUECKZAHLField;
            }
            set {
                this.sTUECKZAHLField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string LAND {
            get {
                return this.lANDField;
            }
            set {
                this.lANDField = value;
            }
        }

        public betragtsdeuro BETRAG {
            get {
                return this.bETRAGField;
            }
            set {
                this.bETRAGField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(ve.Item)]
        public ve VERRECHNUNG {
            get {
                return this.vERRECHNUNGField;
            }
            set {
                this.vERRECHNUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VERRECHNUNGSpecified {
            get {
                return this.vERRECHNUNGFieldSpecified;
            }
            set {
                this.vERRECHNUNGFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "positionen-crypto", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2")]
    public partial class positionencrypto {

        private positioncrypto[] pOSITIONField;

        [System.Xml.Serialization.XmlElementAttribute("POSITION")]
        public positioncrypto[] POSITION {
            get {
                return this.pOSITIONField;
            }
            set {
                this.pOSITIONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "positionen-derivat", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2")]
    public partial class positionenderivat {

        private positionderivat[] pOSITIONField;

        [System.Xml.Serialization.XmlElementAttribute("POSITION")]
        public positionderivat[] POSITION {
            get {
                return this.pOSITIONField;
            }
            set {
                this.pOSITIONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "positionen-reiseverkehr", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3")]
    public partial class positionenreiseverkehr {

        private positionreiseverkehr[] pOSITIONField;

        [System.Xml.Serialization.XmlElementAttribute("POSITION")]
        public positionreiseverkehr[] POSITION {
            get {
                return this.pOSITIONField;
            }
            set {
                this.pOSITIONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "positionen-wertpapier", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2")]
    public partial class positionenwertpapier {

        private positionwertpapier[] pOSITIONField;

        [System.Xml.Serialization.XmlElementAttribute("POSITION")]
        public positionwertpapier[] POSITION {
            get {
                return this.pOSITIONField;
            }
            set {
                this.pOSITIONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-reiseverkehr", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3")]
    public partial class positionreiseverkehr {

        private positionreiseverkehrzahlung sTORNODERZAHLUNGField;

        private positionreiseverkehrzahlung zAHLUNGField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("STORNO-DER-ZAHLUNG")]
        public positionreiseverkehrzahlung STORNODERZAHLUNG {
            get {
                return this.sTORNODERZAHLUNGField;
            }
            set {
                this.sTORNODERZAHLUNGField = value;
            }
        }

        public positionreiseverkehrzahlung ZAHLUNG {
            get {
                return this.zAHLUNGField;
            }
            set {
                this.zAHLUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id {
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-reiseverkehr-zahlung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC3")]
    public partial class positionreiseverkehrzahlung {

        private reisende rEISENDEField;

        private umsatz uMSATZARTField;

        private string lANDField;

        private betragtsdeuro bETRAGField;

        public reisende REISENDE {
            get {
                return this.rEISENDEField;
            }
            set {
                this.rEISENDEField = value;
            }
        }

        public umsatz UMSATZART {
            get {
                return this.uMSATZARTField;
            }
            set {
                this.uMSATZARTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string LAND {
            get {
                return this.lANDField;
            }
            set {
                this.lANDField = value;
            }
        }

        public betragtsdeuro BETRAG {
            get {
                return this.bETRAGField;
            }
            set {
                this.bETRAGField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-transit", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class positiontransit {

        private positiontransitzahlung sTORNODERZAHLUNGField;

        private positiontransitzahlung zAHLUNGField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("STORNO-DER-ZAHLUNG")]
        public positiontransitzahlung STORNODERZAHLUNG {
            get {
                return this.sTORNODERZAHLUNGField;
            }
            set {
                this.sTORNODERZAHLUNGField = value;
            }
        }

        public positiontransitzahlung ZAHLUNG {
            get {
                return this.zAHLUNGField;
            }
            set {
                this.zAHLUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id {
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-transit-zahlung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class positiontransitzahlung {

        private richtung zAHLUNGSRICHTUNGField;

        private string kAPITELNUMMERField;

        private string zAHLUNGSZWECKField;

        private string lANDField;

        private betragtsdeuro bETRAGField;

        private ve vERRECHNUNGField;

        private bool vERRECHNUNGFieldSpecified;

        public positiontransitzahlung() {
            this.vERRECHNUNGField = ve.Item;
        }

        public richtung ZAHLUNGSRICHTUNG {
            get {
                return this.zAHLUNGSRICHTUNGField;
            }
            set {
                this.zAHLUNGSRICHTUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string KAPITELNUMMER {
            get {
                return this.kAPITELNUMMERField;
            }
            set {
                this.kAPITELNUMMERField = value;
            }
        }

        public string ZAHLUNGSZWECK {
            get {
                return this.zAHLUNGSZWECKField;
            }
            set {
                this.zAHLUNGSZWECKField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string LAND {
            get {
                return this.lANDField;
            }
            set {
                this.lANDField = value;
            }
        }

        public betragtsdeuro BETRAG {
            get {
                return this.bETRAGField;
            }
            set {
                this.bETRAGField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(ve.Item)]
        public ve VERRECHNUNG {
            get {
                return this.vERRECHNUNGField;
            }
            set {
                this.vERRECHNUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VERRECHNUNGSpecified {
            get {
                return this.vERRECHNUNGFieldSpecified;
            }
            set {
                this.vERRECHNUNGFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-wertpapier", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2")]
    public partial class positionwertpapier {

        private positionwertpapierzahlung sTORNODERZAHLUNGField;

        private positionwertpapierzahlung zAHLUNGField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("STORNO-DER-ZAHLUNG")]
        public positionwertpapierzahlung STORNODERZAHLUNG {
            get {
                return this.sTORNODERZAHLUNGField;
            }
            set {
                this.sTORNODERZAHLUNGField = value;
            }
        }

        public positionwertpapierzahlung ZAHLUNG {
            get {
                return this.zAHLUNGField;
            }
            set {
                this.zAHLUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id {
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "position-wertpapier-zahlung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2")]
    public partial class positionwertpapierzahlung {

        private richtung zAHLUNGSRICHTUNGField;

        private string kENNZAHLField;

        private string iSINField;

        private string wERTPAPIERBEZEICHNUNGField;

        private object[] itemsField;

        private string lANDField;

        private betragtsdeuro bETRAGField;

        public richtung ZAHLUNGSRICHTUNG {
            get {
                return this.zAHLUNGSRICHTUNGField;
            }
            set {
                this.zAHLUNGSRICHTUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string KENNZAHL {
            get {
                return this.kENNZAHLField;
            }
            set {
                this.kENNZAHLField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string ISIN {
            get {
                return this.iSINField;
            }
            set {
                this.iSINField = value;
            }
        }

        public string WERTPAPIERBEZEICHNUNG {
            get {
                return this.wERTPAPIERBEZEICHNUNGField;
            }
            set {
                this.wERTPAPIERBEZEICHNUNGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NOMINALBETRAG", typeof(nominaltsdwe))]
        [System.Xml.Serialization.XmlElementAttribute("STUECKZAHL", typeof(decimal))]
        [System.Xml.Serialization.XmlElementAttribute("WAEHRUNG", typeof(string), DataType = "token")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string LAND {
            get {
                return this.lANDField;
            }
            set {
                this.lANDField = value;
            }
        }

        public betragtsdeuro BETRAG {
            get {
                return this.bETRAGField;
            }
            set {
                this.bETRAGField = value;
            }
        }
    }
}

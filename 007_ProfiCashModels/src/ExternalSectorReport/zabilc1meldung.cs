using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.ExternalSectorReport
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "zabil-c1-meldung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    [System.Xml.Serialization.XmlRootAttribute("AWV-MELDUNG-ZABILC1", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1", IsNullable = false)]
    public partial class zabilc1meldung {

        private string idField;

        private string vORGAENGERIDField;

        private System.DateTime zEITSTEMPELField;

        private steuer sTEUERANWEISUNGENField;

        private string mELDEMONATField;

        private meldepflichtiger mELDEPFLICHTIGERField;

        private einreicher eINREICHERField;

        private ansprechpartner eINREICHERPERSONField;

        private ansprechpartner aNSPRECHPARTNERField;

        private positiondikap[] bEREICHDIKAPField;

        private positiontransit[] bEREICHTRANSITHANDELField;

        private positiondirinv[] bEREICHDIREKTINVESTITIONENField;

        private fehlanzeige bEREICHFEHLANZEIGEField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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

        public steuer STEUERANWEISUNGEN {
            get {
                return this.sTEUERANWEISUNGENField;
            }
            set {
                this.sTEUERANWEISUNGENField = value;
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

        public meldepflichtiger MELDEPFLICHTIGER {
            get {
                return this.mELDEPFLICHTIGERField;
            }
            set {
                this.mELDEPFLICHTIGERField = value;
            }
        }

        public einreicher EINREICHER {
            get {
                return this.eINREICHERField;
            }
            set {
                this.eINREICHERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("EINREICHER-PERSON")]
        public ansprechpartner EINREICHERPERSON {
            get {
                return this.eINREICHERPERSONField;
            }
            set {
                this.eINREICHERPERSONField = value;
            }
        }

        public ansprechpartner ANSPRECHPARTNER {
            get {
                return this.aNSPRECHPARTNERField;
            }
            set {
                this.aNSPRECHPARTNERField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute("BEREICH-DIKAP")]
        [System.Xml.Serialization.XmlArrayItemAttribute("POSITION", IsNullable = false)]
        public positiondikap[] BEREICHDIKAP {
            get {
                return this.bEREICHDIKAPField;
            }
            set {
                this.bEREICHDIKAPField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute("BEREICH-TRANSITHANDEL")]
        [System.Xml.Serialization.XmlArrayItemAttribute("POSITION", IsNullable = false)]
        public positiontransit[] BEREICHTRANSITHANDEL {
            get {
                return this.bEREICHTRANSITHANDELField;
            }
            set {
                this.bEREICHTRANSITHANDELField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute("BEREICH-DIREKTINVESTITIONEN")]
        [System.Xml.Serialization.XmlArrayItemAttribute("POSITION", IsNullable = false)]
        public positiondirinv[] BEREICHDIREKTINVESTITIONEN {
            get {
                return this.bEREICHDIREKTINVESTITIONENField;
            }
            set {
                this.bEREICHDIREKTINVESTITIONENField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("BEREICH-FEHLANZEIGE")]
        public fehlanzeige BEREICHFEHLANZEIGE {
            get {
                return this.bEREICHFEHLANZEIGEField;
            }
            set {
                this.bEREICHFEHLANZEIGEField = value;
            }
        }
    }
}

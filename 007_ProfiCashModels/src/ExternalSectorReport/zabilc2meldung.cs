using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.ExternalSectorReport
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "zabil-c2-meldung", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2")]
    [System.Xml.Serialization.XmlRootAttribute("AWV-MELDUNG-ZABILC2", Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC2", IsNullable = false)]
    public partial class zabilc2meldung {

        private string idField;

        private string vORGAENGERIDField;

        private System.DateTime zEITSTEMPELField;

        private steuer2 sTEUERANWEISUNGENField;

        private string mELDEMONATField;

        private meldepflichtiger2 mELDEPFLICHTIGERField;

        private einreicher2 eINREICHERField;

        private ansprechpartner2 eINREICHERPERSONField;

        private ansprechpartner2 aNSPRECHPARTNERField;

        private object[] itemsField;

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

        public steuer2 STEUERANWEISUNGEN {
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

        public meldepflichtiger2 MELDEPFLICHTIGER {
            get {
                return this.mELDEPFLICHTIGERField;
            }
            set {
                this.mELDEPFLICHTIGERField = value;
            }
        }

        public einreicher2 EINREICHER {
            get {
                return this.eINREICHERField;
            }
            set {
                this.eINREICHERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("EINREICHER-PERSON")]
        public ansprechpartner2 EINREICHERPERSON {
            get {
                return this.eINREICHERPERSONField;
            }
            set {
                this.eINREICHERPERSONField = value;
            }
        }

        public ansprechpartner2 ANSPRECHPARTNER {
            get {
                return this.aNSPRECHPARTNERField;
            }
            set {
                this.aNSPRECHPARTNERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("BEREICH-DERIVATE", typeof(positionenderivat))]
        [System.Xml.Serialization.XmlElementAttribute("BEREICH-FEHLANZEIGE", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("BEREICH-KRYPTO", typeof(positionencrypto))]
        [System.Xml.Serialization.XmlElementAttribute("BEREICH-WERTPAPIERE", typeof(positionenwertpapier))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}

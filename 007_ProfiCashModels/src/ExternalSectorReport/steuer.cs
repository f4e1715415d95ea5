using System;
using System.Xml.Serialization;

namespace ProfiCash.Models.ExternalSectorReport
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.bundesbank.de/xmw/2025/ZABILC1")]
    public partial class steuer {

        private object tESTField;
    
        public object TEST {
            get {
                return this.tESTField;
            }
            set {
                this.tESTField = value;
            }
        }
    }
}

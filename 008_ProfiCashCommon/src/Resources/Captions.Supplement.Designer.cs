namespace ProfiCash.Common.Resources {
    /// <summary>
    ///   Captions that callers read and the other designer files lack.
    /// </summary>
    public partial class Captions {

        public static string ByAccount {
            get {
                return ResourceManager.GetString("ByAccount", resourceCulture);
            }
        }
        
        public static string DataReporting_AZV {
            get {
                return ResourceManager.GetString("DataReporting_AZV", resourceCulture);
            }
        }
        
        public static string Delete_Directive {
            get {
                return ResourceManager.GetString("Delete_Directive", resourceCulture);
            }
        }
        
        public static string DueDateDemand {
            get {
                return ResourceManager.GetString("DueDateDemand", resourceCulture);
            }
        }
        
        public static string IPO_PUSHBUTTON_DATUM_LAS {
            get {
                return ResourceManager.GetString("IPO_PUSHBUTTON_DATUM_LAS", resourceCulture);
            }
        }
        
        public static string InternationalPaymentOrder_GROUPBOX_257 {
            get {
                return ResourceManager.GetString("InternationalPaymentOrder_GROUPBOX_257", resourceCulture);
            }
        }
        
        public static string InternationalPaymentOrder_GROUPBOX_265 {
            get {
                return ResourceManager.GetString("InternationalPaymentOrder_GROUPBOX_265", resourceCulture);
            }
        }
        
        public static string InternationalPaymentOrder_GROUPBOX_272 {
            get {
                return ResourceManager.GetString("InternationalPaymentOrder_GROUPBOX_272", resourceCulture);
            }
        }
        
        public static string InternationalPaymentOrder_GROUPBOX_286 {
            get {
                return ResourceManager.GetString("InternationalPaymentOrder_GROUPBOX_286", resourceCulture);
            }
        }
        
        public static string InternationalPaymentOrder_PUSHBUTTON_DUMMY {
            get {
                return ResourceManager.GetString("InternationalPaymentOrder_PUSHBUTTON_DUMMY", resourceCulture);
            }
        }
        
        public static string InternationalPaymentOrder_PUSHBUTTON_TOP {
            get {
                return ResourceManager.GetString("InternationalPaymentOrder_PUSHBUTTON_TOP", resourceCulture);
            }
        }
        
        public static string Por_PUSHBUTTON_AUFTRAG {
            get {
                return ResourceManager.GetString("Por_PUSHBUTTON_AUFTRAG", resourceCulture);
            }
        }
        
        public static string Por_PUSHBUTTON_DRUCK {
            get {
                return ResourceManager.GetString("Por_PUSHBUTTON_DRUCK", resourceCulture);
            }
        }
        
        public static string Por_PUSHBUTTON_REPORT {
            get {
                return ResourceManager.GetString("Por_PUSHBUTTON_REPORT", resourceCulture);
            }
        }
        
        public static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        public static string Scroll_Backward {
            get {
                return ResourceManager.GetString("Scroll_Backward", resourceCulture);
            }
        }
        
        public static string Scroll_Backward_10 {
            get {
                return ResourceManager.GetString("Scroll_Backward_10", resourceCulture);
            }
        }
        
        public static string Scroll_End {
            get {
                return ResourceManager.GetString("Scroll_End", resourceCulture);
            }
        }
        
        public static string Scroll_Forward {
            get {
                return ResourceManager.GetString("Scroll_Forward", resourceCulture);
            }
        }
        
        public static string Scroll_Forward_10 {
            get {
                return ResourceManager.GetString("Scroll_Forward_10", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string Sperra_PUSHBUTTON_BEARB {
            get {
                return ResourceManager.GetString("Sperra_PUSHBUTTON_BEARB", resourceCulture);
            }
        }
        
        public static string VoP_Response_Job_Details_Text_NOIBAN {
            get {
                return ResourceManager.GetString("VoP_Response_Job_Details_Text_NOIBAN", resourceCulture);
            }
        }
        
        public static string Vzw_Print_Document_Title {
            get {
                return ResourceManager.GetString("Vzw_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string Wae_Print_Document_Title {
            get {
                return ResourceManager.GetString("Wae_Print_Document_Title", resourceCulture);
            }
        }
        
        public static string Wiz_Cancel_Text {
            get {
                return ResourceManager.GetString("Wiz_Cancel_Text", resourceCulture);
            }
        }
        
        public static string Wiz_Cancel_Title {
            get {
                return ResourceManager.GetString("Wiz_Cancel_Title", resourceCulture);
            }
        }
        
        public static string WpdIdent_NoDepotsAvailableMessage {
            get {
                return ResourceManager.GetString("WpdIdent_NoDepotsAvailableMessage", resourceCulture);
            }
        }
        
        public static string WpdIdent_Print_DocumentTitle {
            get {
                return ResourceManager.GetString("WpdIdent_Print_DocumentTitle", resourceCulture);
            }
        }
        
        public static string zooHBCIID {
            get {
                return ResourceManager.GetString("zooHBCIID", resourceCulture);
            }
        }
    }
}
